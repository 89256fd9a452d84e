<?xml version="1.0" encoding="UTF-8"?>
<!-- KTG report: persons, KTG-AMC salaries and totals per daily sickness allowance insurer. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'KTG-AMC'"/>
      <xsl:with-param name="salary" select="'KTG-AMC-Salary'"/>
      <xsl:with-param name="details" select="true()"/>
    </xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
