<?xml version="1.0" encoding="UTF-8"?>
<!-- UVG report: persons, UVG-LAA salaries and totals per accident insurer. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'UVG-LAA'"/>
      <xsl:with-param name="salary" select="'UVG-LAA-Salary'"/>
      <xsl:with-param name="details" select="true()"/>
    </xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
