<?xml version="1.0" encoding="UTF-8"?>
<!-- Statistic report: persons, statistic salaries and totals for the federal statistical office. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:param name="logo-image" select="''"/>
  <xsl:param name="ELM-Version" select="''"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'BFS-OFS'"/>
      <xsl:with-param name="salary" select="'StatisticSalary'"/>
      <xsl:with-param name="details" select="true()"/>
    </xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
