<?xml version="1.0" encoding="UTF-8"?>
<!-- AHV report: persons, AHV-AVS salaries and totals per compensation fund. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'AHV-AVS'"/>
      <xsl:with-param name="salary" select="'AHV-AVS-Salary'"/>
      <xsl:with-param name="details" select="true()"/>
    </xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
